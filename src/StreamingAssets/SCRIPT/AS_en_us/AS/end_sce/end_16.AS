Ending 16
end()
