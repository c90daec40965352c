Ending 24
end()
