Ending 12
end()
